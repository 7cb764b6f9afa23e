#!/usr/bin/env bash
cd "$(dirname "$0")"
project=src/Solution/ReaderProgram/ReaderProgram
bin=$project/bin/Debug
rm -f $bin/Employee.xml $bin/ModifiedUSAOrders.csv
output=$(dotnet run --project $project < /dev/null) || { echo "$output"; exit 1; }
passed=0 failed=0
check() { if [ $2 = 0 ]; then passed=$((passed + 1)); else failed=$((failed + 1)); echo "miss: job $1"; fi; }
has() { grep -qF -- "$1" <<< "$output"; }
has "Name = Alfreds Futterkiste" && has '<Customer CustomerID="LAZYK">'; check 1 $?
has 'OrderID="10250"'; check 2 $?
! has 'OrderID="10249"'; check 2 $?
[ "$(grep -c "Name using .*: Bon app'" <<< "$output")" = 2 ]; check 3 $?
has "Value: LAKZY" && has "Value: Alex Sample"; check 4 $?
grep -q "<Age>27</Age>" $bin/Employee.xml && has '<Employee ID="R4322">'; check 5 $?
has "Title NameBook Reviews" && has "Book Price39.99"; check 6 $?
has "Customer ID: TOMSP, Ship Date: 2024-07-05, Ship Address: USA"; check 7 $?
has "Mario Pontes"; check 8 $?
! has "Karin Josephs"; check 8 $?
diff <(awk -F, -v OFS=, '$4 == "USA" { $6 += 2.42 } 1' $project/Input/CustomerOrder.csv) $bin/ModifiedUSAOrders.csv; check 9 $?
echo "$passed passed, $failed failed"
[ $failed = 0 ]
